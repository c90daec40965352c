Ending 28
end()
