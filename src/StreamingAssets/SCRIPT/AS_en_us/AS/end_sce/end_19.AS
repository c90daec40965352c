Ending 19
end()
