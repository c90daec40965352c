Ending 06
end()
